-- Ajustes: los nombres de los estados de una transferencia (clsTransferencia los lee como RTO_DESCRIPCION y TRI_ESTADO).
INSERT INTO ptv_estado_transferencia (RTO_ID, RTO_DESCRIPCION) VALUES
    (1, 'PENDIENTE'),
    (2, 'RECIBIDA'),
    (3, 'DEVOLUCION');

-- Ajustes del reporte de maximos y minimos: 30 dias de ventas analizados, 15 dias de abastecimiento y 5 dias hasta que
-- llega el pedido.
INSERT INTO ptv_ajuste_max_min (DIAS_ANALIZAR, ABSTECIMIENTO_ANALIZAR_TA, DIASLLEGARPEDIDO_ANALIZAR_TR) VALUES (30, 15, 5);
