-- Ajustes: los nombres de los estados de una transferencia (clsTransferencia los lee como RTO_DESCRIPCION y TRI_ESTADO).
INSERT INTO ptv_estado_transferencia (RTO_ID, RTO_DESCRIPCION) VALUES
    (1, 'PENDIENTE'),
    (2, 'RECIBIDA'),
    (3, 'DEVOLUCION');
