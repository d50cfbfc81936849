-- prc_ptv_mantenimiento_rebate (clsRebate): rebates, notas de credito de un proveedor sobre una factura: cabecera
-- (ptv_rebate, REH_ID), lineas por producto (ptv_det_rebate, REM_ID) y los lotes que tomaron el costo nuevo
-- (ptv_rebate_inventario, RDI_).
--   INSERT: cabecera; devuelve su REH_ID. INSERT_LINE: linea de un producto (monto de la nota, existencia, costo unitario y
--     total, costo total y unitario nuevos); devuelve su REM_ID.
--   INSERT_DETALLE: los lotes con existencia de la unidad de venta de la linea del producto REM_PRD_ID, en la empresa del
--     rebate, toman el costo unitario nuevo RDI_COSTO; cada lote queda en ptv_rebate_inventario con su costo anterior y su
--     saldo; devuelve los lotes cambiados.
-- Sentencias elegidas para los metodos que reciben la sentencia:
--   funBorrar: BORRAR, el rebate REH_ID de la empresa REM_EMPRESA con sus lineas; devuelve las cabeceras borradas.
--   funSelect: SELECT, los rebates del proveedor REH_TER_ID (0: todos), factura REH_FACTURA, empresa y estado REH_ESTADO,
--     con la razon social del proveedor.
--   funSelectUno: SELECT_UNO, las lineas del rebate REH_ID (0: todos) con factura REH_FACTURA.
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_rebate(
    IN varSentencia VARCHAR(50),
    IN REH_ID INT,
    IN REH_TER_ID INT,
    IN REH_ESTADO INT,
    IN REM_EMPRESA INT,
    IN REH_FACTURA VARCHAR(50),
    IN REH_MONTO_TOTAL DECIMAL(18,4),
    IN REM_CODIGO_PROD VARCHAR(50),
    IN REM_PRODUCTO VARCHAR(300),
    IN REM_MONTO_NC DECIMAL(18,4),
    IN REM_STOCK_ACTUAL INT,
    IN REM_COSTO_UNITARIO DECIMAL(18,4),
    IN REM_FACTOR INT,
    IN REM_COSTO_TOTAL DECIMAL(18,4),
    IN REM_NUEVO_COSTO_TOTAL DECIMAL(18,4),
    IN REM_NUEVO_COSTO_UNITARIO DECIMAL(18,4),
    IN REM_PRU_ID INT,
    IN REM_PRD_ID INT,
    IN RDI_COSTO DECIMAL(18,4),
    IN REM_USUARIO_CREA VARCHAR(50))
BEGIN
    DECLARE intRehID INT DEFAULT REH_ID;
    DECLARE intEmpresa INT DEFAULT REM_EMPRESA;
    DECLARE intTerID INT DEFAULT REH_TER_ID;
    DECLARE varFactura VARCHAR(50) DEFAULT REH_FACTURA;
    DECLARE intEstado INT DEFAULT REH_ESTADO;
    DECLARE intPrdID INT DEFAULT REM_PRD_ID;
    DECLARE decCostoNuevo DECIMAL(18,4) DEFAULT RDI_COSTO;
    DECLARE varUsuario VARCHAR(50) DEFAULT REM_USUARIO_CREA;
    DECLARE intFilas INT;
    CASE
    WHEN varSentencia = 'INSERT' THEN
        INSERT INTO ptv_rebate (REH_TER_ID, REH_ESTADO, REM_EMPRESA, REH_FACTURA, REH_MONTO_TOTAL, REM_USUARIO_CREA, REH_FECHA_CREA)
        VALUES (intTerID, intEstado, intEmpresa, varFactura, REH_MONTO_TOTAL, varUsuario, NOW());
        SELECT LAST_INSERT_ID() AS REH_ID;
    WHEN varSentencia = 'INSERT_LINE' THEN
        INSERT INTO ptv_det_rebate (REH_ID, REM_EMPRESA, REM_CODIGO_PROD, REM_PRODUCTO, REM_MONTO_NC, REM_STOCK_ACTUAL,
            REM_COSTO_UNITARIO, REM_FACTOR, REM_COSTO_TOTAL, REM_NUEVO_COSTO_TOTAL, REM_NUEVO_COSTO_UNITARIO, REM_PRU_ID, REM_PRD_ID,
            REM_USUARIO_CREA, REM_FECHA_CREA)
        VALUES (intRehID, intEmpresa, REM_CODIGO_PROD, REM_PRODUCTO, REM_MONTO_NC, REM_STOCK_ACTUAL, REM_COSTO_UNITARIO, REM_FACTOR,
            REM_COSTO_TOTAL, REM_NUEVO_COSTO_TOTAL, REM_NUEVO_COSTO_UNITARIO, REM_PRU_ID, intPrdID, varUsuario, NOW());
        SELECT LAST_INSERT_ID() AS REM_ID;
    WHEN varSentencia = 'INSERT_DETALLE' THEN
        INSERT INTO ptv_rebate_inventario (REH_ID, DEI_ID, RDI_COSTO, RDI_COSTO_NUEVO, RDI_CANTIDAD_SALDO, RDI_USUARIO_CREA, RDI_FECHA_CREA)
        SELECT intRehID, d.DEI_ID, d.DEI_COSTO, decCostoNuevo, d.DEI_CANTIDAD, varUsuario, NOW()
        FROM ptv_det_rebate m
        JOIN ptv_rebate h ON h.REH_ID = m.REH_ID
        JOIN ptv_inventario i ON i.PRU_ID = m.REM_PRU_ID AND i.INV_EMP_ID = h.REM_EMPRESA
        JOIN ptv_det_inventario d ON d.INV_ID = i.INV_ID AND d.DEI_CANTIDAD > 0
        WHERE m.REH_ID = intRehID AND m.REM_PRD_ID = intPrdID;
        SET intFilas = ROW_COUNT();
        UPDATE ptv_det_inventario d
        JOIN ptv_inventario i ON i.INV_ID = d.INV_ID
        JOIN ptv_det_rebate m ON m.REM_PRU_ID = i.PRU_ID AND m.REH_ID = intRehID AND m.REM_PRD_ID = intPrdID
        JOIN ptv_rebate h ON h.REH_ID = m.REH_ID AND h.REM_EMPRESA = i.INV_EMP_ID
        SET d.DEI_COSTO = decCostoNuevo
        WHERE d.DEI_CANTIDAD > 0;
        SELECT intFilas AS FILAS;
    WHEN varSentencia = 'BORRAR' THEN
        DELETE m FROM ptv_det_rebate m JOIN ptv_rebate h ON h.REH_ID = m.REH_ID
        WHERE h.REH_ID = intRehID AND h.REM_EMPRESA = intEmpresa;
        DELETE h FROM ptv_rebate h WHERE h.REH_ID = intRehID AND h.REM_EMPRESA = intEmpresa;
        SELECT ROW_COUNT() AS FILAS;
    WHEN varSentencia IN ('SELECT', 'SELECT_UNO') THEN
        SELECT h.REH_ID, h.REH_TER_ID, h.REH_ESTADO, h.REH_FACTURA, h.REH_MONTO_TOTAL, h.REH_FECHA_CREA, h.REM_EMPRESA,
               m.REM_CODIGO_PROD, m.REM_PRODUCTO, m.REM_MONTO_NC, m.REM_STOCK_ACTUAL, m.REM_COSTO_UNITARIO, m.REM_FACTOR,
               m.REM_COSTO_TOTAL, m.REM_NUEVO_COSTO_TOTAL, m.REM_NUEVO_COSTO_UNITARIO, m.REM_PRU_ID, m.REM_PRD_ID,
               h.REM_USUARIO_CREA, t.PRV_RAZONSOCIAL AS TER_RAZONSOCIAL
        FROM ptv_rebate h
        LEFT JOIN ptv_det_rebate m ON m.REH_ID = h.REH_ID AND varSentencia = 'SELECT_UNO'
        LEFT JOIN gen_proveedor t ON t.PRV_ID = h.REH_TER_ID
        WHERE (IFNULL(intRehID, 0) = 0 OR h.REH_ID = intRehID)
          AND (IFNULL(intTerID, 0) = 0 OR h.REH_TER_ID = intTerID)
          AND IFNULL(h.REH_FACTURA, '') LIKE CONCAT('%', IFNULL(varFactura, ''), '%')
          AND (intEmpresa IS NULL OR h.REM_EMPRESA = intEmpresa)
          AND (intEstado IS NULL OR h.REH_ESTADO = intEstado)
          AND (varSentencia = 'SELECT' OR m.REM_ID IS NOT NULL)
        ORDER BY h.REH_ID, m.REM_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_rebate', varSentencia);
    END CASE;
END //
DELIMITER ;
